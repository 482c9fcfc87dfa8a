Shader "Custom/TransparentAlphaPattern" {}
